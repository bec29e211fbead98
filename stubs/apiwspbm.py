#!/usr/bin/env python3
"""Stand-in for the ApiWsPbm web service (Service1.asmx), for DalreBex's tests and demo.

It answers the one SOAP 1.1 call that DalreBex makes, ConnectionString (namespace
http://tempuri.org/), with the connection string given at start; any other call gets a SOAP fault.

usage: python3 apiwspbm.py --porta 8731 --conexao "Provider=SQLOLEDB.1;Data Source=127.0.0.1,14331;..."
Port 0 takes a free port; the first line printed names the port in use.
"""
import argparse
import http.server
import re
from xml.sax.saxutils import escape

ENVELOPE = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
            '<soap:Body>%s</soap:Body></soap:Envelope>')


def servidor(porta, conexao):
    class Handler(http.server.BaseHTTPRequestHandler):
        def do_POST(self):
            corpo = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8', 'replace')
            if re.search(r'<(\w+:)?ConnectionString\b[^>]*xmlns="http://tempuri.org/"', corpo) or \
                    self.headers.get('SOAPAction', '').strip('"') == 'http://tempuri.org/ConnectionString':
                status, resposta = 200, ('<ConnectionStringResponse xmlns="http://tempuri.org/"><ConnectionStringResult>%s'
                                         '</ConnectionStringResult></ConnectionStringResponse>' % escape(conexao))
            else:
                status, resposta = 500, ('<soap:Fault><faultcode>soap:Client</faultcode>'
                                         '<faultstring>Metodo desconhecido</faultstring></soap:Fault>')
            dados = (ENVELOPE % resposta).encode('utf-8')
            self.send_response(status)
            self.send_header('Content-Type', 'text/xml; charset=utf-8')
            self.send_header('Content-Length', str(len(dados)))
            self.end_headers()
            self.wfile.write(dados)

        def log_message(self, *args):
            pass

    return http.server.ThreadingHTTPServer(('127.0.0.1', porta), Handler)


if __name__ == '__main__':
    argumentos = argparse.ArgumentParser()
    argumentos.add_argument('--porta', type=int, default=8731)
    argumentos.add_argument('--conexao', required=True)
    opcoes = argumentos.parse_args()
    http_server = servidor(opcoes.porta, opcoes.conexao)
    print('apiwspbm em 127.0.0.1:%d' % http_server.server_address[1], flush=True)
    http_server.serve_forever()
