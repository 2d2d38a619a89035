#!/usr/bin/env python3
"""Stand-ins for the servers that the add-in talks to and that can't be had here, on localhost:
- the file server (HTTPS, with a self-signed certificate for localhost that Mono is made to trust):
  upload and delete of files by key, registration of uploads (mailapi/post/hugefile), the answer
  to the add-in's protocol probe, and the download links that the add-in writes into the mail,
  which give each file back under the name it was uploaded with;
- the WCF service (HTTPS with the same certificate, SOAP 1.1 as BasicHttpBinding sends it): homedir,
  insert_file_data;
- an SMTP server that saves each message it accepts.
The known accounts (service number, domain, home folder) are in accounts.txt beside this file.
Uploads (their names in names/), registrations (registrations.jsonl) and mails are kept in the data folder.
Usage: servers.py DATA_DIR FILE_PORT WCF_PORT SMTP_PORT
"""
import email
import email.policy
import hashlib
import html
import json
import os
import socketserver
import ssl
import subprocess
import sys
import threading
import time
import urllib.parse
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
DATA = os.path.abspath(sys.argv[1])
UPLOADS = os.path.join(DATA, 'uploads')
NAMES = os.path.join(DATA, 'names')
MAILS = os.path.join(DATA, 'mail')
LOCK = threading.Lock()


def accounts():
    """service number -> (domain, home folder)"""
    known = {}
    with open(os.path.join(HERE, 'accounts.txt'), encoding='utf-8') as f:
        for line in f:
            fields = line.split()
            if fields and not fields[0].startswith('#'):
                known[fields[0]] = (fields[1], fields[2])
    return known


def upload_path(key):
    if not key or '/' in key or key.startswith('.'):
        return None
    return os.path.join(UPLOADS, key)


def register(via, cid, account, sid, size, fields):
    """The rules of both registrations: a known service number with the account in its domain, and
    a stored upload whose key carries that cid and sid, of that size. Answers "ok" or what failed."""
    known = accounts()
    if cid not in known:
        return 'unknown service number'
    if account.rpartition('@')[2] != known[cid][0]:
        return 'account not in the service domain'
    keys = [k for k in os.listdir(UPLOADS) if k.split('_')[2:4] == [cid, sid]]
    if not keys:
        return 'no upload for this sid'
    if str(os.path.getsize(os.path.join(UPLOADS, keys[0]))) != str(size):
        return 'size does not match the upload'
    record = dict(fields, via=via, account=account, upload=keys[0], time=time.time())
    with LOCK, open(os.path.join(DATA, 'registrations.jsonl'), 'a', encoding='utf-8') as f:
        f.write(json.dumps(record, ensure_ascii=False) + '\n')
    return 'ok'


def registrations():
    try:
        with open(os.path.join(DATA, 'registrations.jsonl'), encoding='utf-8') as f:
            return [json.loads(line) for line in f]
    except FileNotFoundError:
        return []


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def body(self):
        if self.headers.get('Transfer-Encoding', '').lower() == 'chunked':
            data = b''
            while True:
                size = int(self.rfile.readline().split(b';')[0], 16)
                data += self.rfile.read(size)
                self.rfile.readline()
                if size == 0:
                    return data
        return self.rfile.read(int(self.headers.get('Content-Length', 0)))

    def answer(self, data, status=200, ctype='text/plain; charset=utf-8', name=None):
        if isinstance(data, str):
            data = data.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', ctype)
        if name is not None:
            self.send_header('Content-Disposition', "attachment; filename*=UTF-8''" + urllib.parse.quote(name, safe=''))
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(data)


class FileServer(Handler):
    def do_HEAD(self):
        self.answer('')

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path != '/file/file_security_download.php':
            return self.answer('file server stand-in')
        q = urllib.parse.parse_qs(url.query)
        for r in registrations():
            if [r['sid']] == q.get('sid') and [r['account']] == q.get('id'):
                with open(os.path.join(UPLOADS, r['upload']), 'rb') as f, open(os.path.join(NAMES, r['upload']), encoding='utf-8') as n:
                    return self.answer(f.read(), ctype='application/octet-stream', name=n.read())
        self.answer('no such file', 404)

    def multipart(self):
        msg = email.message_from_bytes(b'Content-Type: ' + self.headers['Content-Type'].encode() + b'\r\n\r\n' + self.body(),
                                       policy=email.policy.HTTP)
        parts = {}
        for p in msg.iter_parts():
            parts[p.get_param('name', header='content-disposition')] = p.get_payload(decode=True)
            if p.get_filename() is not None:
                parts['filename'] = p.get_filename()
        return parts

    def do_POST(self):
        path = urllib.parse.urlsplit(self.path).path
        if path == '/file/file_security_upload.php':
            parts = self.multipart()
            target = upload_path(parts.get('fdata', b'').decode().strip())
            if target is None or 'uploadfile' not in parts:
                return self.answer('0')
            with open(target, 'wb') as f:
                f.write(parts['uploadfile'])
            with open(os.path.join(NAMES, os.path.basename(target)), 'w', encoding='utf-8') as f:
                f.write(parts.get('filename', ''))
            self.answer('1')
        elif path == '/file/file_security_delete.php':
            target = upload_path(self.multipart().get('fdata', b'').decode().strip())
            if target is None or not os.path.exists(target):
                return self.answer('0')
            os.remove(target)
            os.remove(os.path.join(NAMES, os.path.basename(target)))
            self.answer('1')
        elif path == '/new_zalviren_web/index.php/mailapi/post/hugefile':
            form = {k: v[0] for k, v in urllib.parse.parse_qs(self.body().decode('utf-8')).items()}
            if form.get('hash') != hashlib.sha256(form.get('key', '').encode()).hexdigest():
                item = 'hash does not match key'
            else:
                item = register('http', form.get('cid'), form.get('id', ''), form.get('sid'), form.get('file_size'), form)
            self.answer(json.dumps({'result': 'success' if item == 'ok' else 'fail', 'item': item}), ctype='application/json')
        else:
            self.answer('not found', 404)


SOAP = 'http://schemas.xmlsoap.org/soap/envelope/'


class WcfService(Handler):
    def do_POST(self):
        call = ET.fromstring(self.body()).find('{%s}Body' % SOAP)[0]
        op = call.tag.rpartition('}')[2]
        args = {c.tag.rpartition('}')[2]: c.text or '' for c in call}
        if op == 'homedir':
            home = accounts().get(args['svcno'])
            result = home[1] + '/' + args['server'] if home else ''
        elif op == 'insert_file_data':
            result = register('wcf', args['cid'], args['id'] + '@' + args['domain'], args['sid'], args['file_size'], args)
        else:
            fault = '<s:Fault><faultcode>s:Client</faultcode><faultstring>not served: %s</faultstring></s:Fault>' % html.escape(op)
            return self.answer('<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP, fault), 500, 'text/xml; charset=utf-8')
        self.answer('<s:Envelope xmlns:s="%s"><s:Body><%sResponse xmlns="http://tempuri.org/"><%sResult>%s</%sResult></%sResponse></s:Body></s:Envelope>'
                    % (SOAP, op, op, html.escape(result), op, op), ctype='text/xml; charset=utf-8')


class Smtp(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write(line.encode() + b'\r\n')

    def handle(self):
        self.reply('220 localhost SMTP stand-in')
        for line in self.rfile:
            verb = line.decode('utf-8', 'replace').strip().split(' ')[0].upper()
            if verb in ('EHLO', 'HELO'):
                self.reply('250 localhost')
            elif verb == 'DATA':
                self.reply('354 end with <CRLF>.<CRLF>')
                lines = []
                for data in self.rfile:
                    if data == b'.\r\n':
                        break
                    lines.append(data[1:] if data.startswith(b'.') else data)
                with LOCK:
                    name = os.path.join(MAILS, '%d-%d.eml' % (time.time() * 1000, len(os.listdir(MAILS))))
                    with open(name, 'wb') as f:
                        f.write(b''.join(lines))
                self.reply('250 saved')
            elif verb == 'QUIT':
                return self.reply('221 bye')
            else:
                self.reply('250 ok')


def certificate():
    # Mono finds a certificate's issuer by name: each new one gets a name of its own.
    cert, key = os.path.join(DATA, 'cert.pem'), os.path.join(DATA, 'key.pem')
    if not os.path.exists(cert):
        subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '365', '-subj', '/O=stand-in %d/CN=localhost' % time.time(),
                        '-addext', 'subjectAltName=DNS:localhost', '-keyout', key, '-out', cert], check=True, capture_output=True)
        subprocess.run(['cert-sync', '--user', cert], check=True, capture_output=True)
    return cert, key


def main():
    for folder in (UPLOADS, NAMES, MAILS):
        os.makedirs(folder, exist_ok=True)
    file_port, wcf_port, smtp_port = map(int, sys.argv[2:5])
    files, wcf = ThreadingHTTPServer(('localhost', file_port), FileServer), ThreadingHTTPServer(('localhost', wcf_port), WcfService)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(*certificate())
    for server in (files, wcf):
        server.socket = context.wrap_socket(server.socket, server_side=True)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    servers = [files, wcf, socketserver.ThreadingTCPServer(('localhost', smtp_port), Smtp)]
    for server in servers[1:]:
        threading.Thread(target=server.serve_forever, daemon=True).start()
    print('stand-ins ready', flush=True)
    files.serve_forever()


if __name__ == '__main__':
    main()
